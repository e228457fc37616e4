# make: builds the stand-ins into web/Bin and the database; make test: runs the NUnit tests
# against the site served on port 18081 with a fresh database and that address as its Host, which
# App_Data/Test.config sets while they run; make run: serves it on port 8080.
BIN = web/Bin
DB = web/App_Data/GeoTwitter.db
TEST_PORT = 18081
SITE = http://127.0.0.1:$(TEST_PORT)
TEST_CONFIG = web/App_Data/Test.config

all: $(BIN)/Stubs.dll $(BIN)/accounts.txt $(DB)

$(BIN)/Stubs.dll: stubs/*.cs
	mkdir -p $(BIN)
	mcs -nologo -t:library -out:$@ -r:System.Data -r:System.Xml.Linq -r:System.Web.Extensions -r:Mono.Data.Sqlite stubs/*.cs

$(BIN)/accounts.txt: stubs/accounts.txt
	mkdir -p $(BIN)
	cp $< $@

$(DB):
	sqlite3 $@ < web/App_Data/schema.sql

tests/bin/SiteTests.dll: tests/*.cs
	mkdir -p tests/bin
	mcs -nologo -t:library -out:$@ -pkg:nunit -r:System.Data -r:System.Xml.Linq -r:Mono.Data.Sqlite tests/*.cs

test: tests/bin/SiteTests.dll
	rm -f $(DB)
	$(MAKE) all
	echo '<appSettings><add key="Host" value="$(SITE)"/></appSettings>' > $(TEST_CONFIG)
	server/serve.sh $(TEST_PORT) & pid=$$!; \
	for i in $$(seq 60); do curl -sf -o /dev/null $(SITE)/SignIn.aspx && break; sleep 1; done; \
	SITE=$(SITE) DB=$(CURDIR)/$(DB) nunit-console -nologo -noshadow -noresult tests/bin/SiteTests.dll; rc=$$?; \
	kill $$pid; rm -f $(TEST_CONFIG); exit $$rc

run: all
	rm -f $(TEST_CONFIG)
	server/serve.sh 8080

.PHONY: all test run
